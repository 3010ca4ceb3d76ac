using System;

namespace Payroll
{
	public class Utilities {
		
		/// <summary>
		/// Any value that cannot be parsed, including an empty string, gives 0 rather than an
		/// exception.
		/// </summary>
		public double ToDouble(object val) {
		//Converts anything to a string, then removes any occurence of a comma, and converts to double.
			double d = 0;
			try {d = Convert.ToDouble(Uncomma(val));
			}
			catch {
				return 0;
			}
			return d;
		}
		
		public string Uncomma(object so) {
		//Removes the effect of putting thousand separators in a number representation, eg. 123,456
			string s = Convert.ToString(so);
			char[] c = s.ToCharArray();
			s = string.Empty;
			int i=0;
			
			while (i<c.Length) {
				// Spaces are dropped as well as commas, because Comma writes ", " as its
				// separator.
				if (c[i] == ',' | c[i] == ' ') { 
				}
				else s = s + c[i];
				i++;
			}
			return s;
		}
		
		public string Comma(object so) {
			string s = Convert.ToString(so);
			if (s=="") return "";
			string s2 = string.Empty;
			s = s.Trim();
			string[] s3 = s.Split(".".ToCharArray());
			// Only the whole part gets separators; the fraction is reattached at the end, so
			// "1234567.5" becomes "1, 234, 567.50".
			s = s3[0];//The bit after the decimal place is padded to two decimals further on and appended.
			// Leading digits before the first group. For "1234567", length 7 gives r = 1.
			int r = s.Length%3;//This is the remainder, when total string length is divided by 3.
			// Number of full groups of three. For "1234567", d = 2.
			int d = s.Length/3;//This is the quotient, when total string length is divided by3.
			if (d!=0){
				for (int i=0; i<d; i++) {
					// Each inserted ", " adds two characters, so the next group of three starts
					// five places on. For "1234567" this gives "1, 234567", then "1, 234, 567".
					s2 = s.Insert(r+(i*5),", ");
					s = s2;
				}
				
				// For "123456", r = 0, so the first insert goes at position 0. The comma and its
				// space are removed here.
				if (r==0) s = s.Remove(0,2);//if r=0, a comma would have inserted at the beginning, and it needs to be removed.
			}
			//The following takes care of the insertion of a comma immediately after a '-' sign.
			if (s.Length > 2) {
				char[] c = s.ToCharArray();
				// A sign counts as a digit when grouping, so "-123" becomes "-, 123" before this
				// step.
				if (c[0] =='-' & c[1] ==','){
					s = s.Remove(1,2);
				}
			}
			//The following takes care of how the fraction is appended.
			if (s3.Length > 1) {
				// A fraction of two or more digits is kept as it is; one digit is padded with a
				// zero.
				if (s3[1].Length > 1) return s + "." + s3[1];
				else {
					return s + "." + s3[1] + "0";
				}
			}
			else return s + ".00";
		}
		
		public string SQLString(string s) {	
		//Replaces a string with ' with `. This is necessary because syntax uses ' to delimit strings.
			s = s.Replace("\'","`");
			return s;
		}
		
		public string DisplayString(string s) {
		//Replaces a ` with '. This is necessary to display a zone with '.
			s = s.Replace("`","\'");
			return s;
		}
		
	}
}
