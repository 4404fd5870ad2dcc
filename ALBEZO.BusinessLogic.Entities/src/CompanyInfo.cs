/*
 * Holds one row of company details mapped to the CompanyDetails table: company name, logo path,
 * info text, fax number and a flag for including the fax. The key is kept in a nullable field.
 * CompanyInfoID only reads it, while the overridden ID both reads and writes it.
 */
using System;
using Solvetix.Core;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Summary description for CompanyInfo.
	/// </summary>
	[TableMapping("CompanyDetails")]
	public class CompanyInfo : Entity
	{
		private Nullable<Int32> _companyInfoID;
		private String _logoPath;
		private String _companyName;
		private String _info;
		private String _companyFax;
		private Boolean _incluceFax;

		#region Constructors

		public CompanyInfo()
		{
			_companyInfoID = null;
			_logoPath = String.Empty;
			_companyName = String.Empty;
			_info = String.Empty;
			_companyFax = String.Empty;
			_incluceFax = false;
		}

		
		/// <summary>
		/// Sets every field except the logo path. The logo path keeps the field default of null,
		/// not the empty string that the parameterless constructor gives.
		/// </summary>
		public CompanyInfo(Nullable<Int32> companyInfoID, String companyName, 
			String info, String copmanyFax, Boolean includeFax)
		{
			_companyInfoID = companyInfoID;
			_companyName = companyName;
			_info = info;
			_companyFax = copmanyFax;
			_incluceFax = includeFax;
		}
		#endregion


		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			// Entity implements IDomainObject, so this cast always succeeds and never returns
			// null.
			return this as IDomainObject;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Read-only. The key can be changed only through ID.
		/// </summary>
		public Nullable<Int32> CompanyInfoID
		{
			get
			{
				return _companyInfoID;
			}
		}

		[SimpleFieldMapping("LogoPath")]
		public String LogoPath
		{
			get{return _logoPath;}
			set{_logoPath = value;}
		}

		[SimpleFieldMapping("IncluceFax")]
		public Boolean IncluceFax
		{
			get{return _incluceFax;}
			set{_incluceFax = value;}
		}

		[SimpleFieldMapping("Info")]
		public String Info
		{
			get{return _info;}
			set{_info = value;}
		}

		[SimpleFieldMapping("CompanyFax")]
		public String CompanyFax
		{
			get{return _companyFax;}
			set{_companyFax = value;}
		}

		[SimpleFieldMapping("CompanyName")]
		public String CompanyName
		{
			get{return _companyName;}
			set{_companyName = value;}
		}
		#endregion
		#region ID Definition
		/// <summary>
		/// ID Property.
		/// <b>Casted</b> to CompanyInfoID type.
		/// </summary>
		[PrimaryKeyMapping("CompanyInfoID")]
		public override object ID
		{
			get{return _companyInfoID;}
			// Casting to Nullable<Int32> keeps null, so the key can be reset to null through this
			// setter.
			set{_companyInfoID = (Nullable<Int32>)value;}
		}
		#endregion
	}
}
