using System.Data;



namespace ALBEZO.Reports.Common
{
	/// <summary>
	/// ReportDataGenerator builds the DataSet that the Report will need.
	/// </summary>
	public abstract class ReportDataGenerator
	{
		/// <summary>
		/// Create the table structure.
		/// Tables needs all the columns.
		/// </summary>
		protected abstract DataTable[] CreateTable();

		/// <summary>
		/// Create the DataRelations between the tables.
		/// </summary>
		protected abstract DataRelation[] CreateRelations();
		
		/// <summary>
		/// Fill the tables with the info.
		/// </summary>
		protected abstract void FillTables();
		
		public DataSet Generate()
		{

			DataSet data = new DataSet();
		
			// Tables go in first because relations refer to their columns, which must already
			// belong to this DataSet.
			data.Tables.AddRange(CreateTable());
			DataRelation[] relations = CreateRelations();
			// A generator with no relations may return null.
			if(relations != null)
				data.Relations.AddRange(CreateRelations());
			// Filling comes last, so rows are checked against the relations' constraints as they
			// are added.
			FillTables();
			return data;
		}

	}
}
