/*
 * Builds a Datasource from the database path and keeps its connection result. The Utilities helper
 * is created only when the connection opened, so otherwise it stays null.
 */
using System;

namespace Payroll
{
	public class Payroll
	{
		private Datasource datasource;
		private Utilities utilities;
		
		private bool connected = false;
		
		public Payroll (String dbq){
			datasource = new Datasource(dbq);
			connected = datasource.Connected;
			if (connected) {
				utilities = new Utilities();
			}
		}
		
		
		public bool Connected {
			get {
				return connected;
			}
		}
		
		public Datasource Datasource
		{
			get {return datasource;}
		}
		
		public Utilities Utilities {
			get {return utilities;}
		}
		
	}
}
