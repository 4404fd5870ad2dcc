/*
 * Pairs a numeric id with a display name, once for task statuses and once for project statuses.
 * Each class returns only its name from ToString, so a control that shows items by their ToString
 * text displays the name while the id stays in the item.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using ALBEZO.Localization;
using ALBEZO.BusinessLogic.Entities;
using ALBEZO.BusinessLogic.Operations;
using ETTGUI=ALBEZO.GUI;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Solvetix.Core;

namespace ALBEZO.GUI
{
	public class taskStatus
	{
		public int Id;
		public string Name;

		public taskStatus(int id, string name)
		{
			Id = id;
			Name = name;
		}

		/// <summary>
		/// Two statuses with the same name but different ids show identical text.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}

	public class projectStatus
	{
		public int Id;
		public string Name;

		public projectStatus(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
