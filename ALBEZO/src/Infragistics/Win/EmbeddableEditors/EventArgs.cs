/*
 * Declares rich-text editor state flags and open or save dialog action codes.
 */
using System;

namespace Infragistics.Win.EmbeddableEditors
{
	[Flags]
	public enum RichTextEditorStates
	{
		InEditMode = 1
	}

	public enum RichTextEditorAction
	{
		OpenFileThroughDialog = 0,
		SaveFileThroughDialog = 1
	}
}
