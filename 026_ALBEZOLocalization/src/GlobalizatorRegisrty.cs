using System.Windows.Forms;

namespace ALBEZO.Localization
{
	public class GlobalizatorRegisrty
	{			
		
		private static GlobalizatorRegisrty _instance = null;
		
		private static GlobalizatorRegisrty Instance{
			get{
				if(_instance==null)
					_instance = new GlobalizatorRegisrty();
				return _instance;
			}
		}	
	
		private Globalizator _globalizator=new Globalizator();
		public static Globalizator Globalizator{
			get{
				// Every access resets the culture to en-US, so a caller's change lasts only until
				// the next access.
				Instance._globalizator.TranslateCulture = new System.Globalization.CultureInfo("en-US");
				return Instance._globalizator;}
		}
		public GlobalizatorRegisrty() {		   
		}
		
	}
}
