/*
 * Contract for copying a source domain object to a target under a new name that is validated
 * first, using a TreeView to fill and copy.
 */
using Solvetix.Core.Interfaces;
using System.Windows.Forms;

namespace ALBEZO.Controls
{
	public interface ICopyEntity
	{
		IDomainObject SourceObject { get; }
		IDomainObject TgrObject { get; }
		string SourceObjectName { get; }
		string TgrObjectName { get; }
		string NewName { get; set; }
		bool ValidateNewName(string newName);

		void DoCopy(TreeView treeView);
		void FillTreeView(TreeView treeView);
	}
}
