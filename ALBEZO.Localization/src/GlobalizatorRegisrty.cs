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
	
		private Globalizator _globalizator=new Globalizator{TranslateCulture = new System.Globalization.CultureInfo("en-US")};
		public static Globalizator Globalizator{
			get{
				// The culture starts as en-US when the registry is created; a caller's change is kept.
				return Instance._globalizator;}
		}
		public GlobalizatorRegisrty() {		   
		}
		
	}
}
