/*
 * Entity for one TT_Terms row: payment terms known only by a Title. TermsID and the overridden ID
 * share _termsID, so setting either one sets the primary key the mapping uses.
 */
using System;
using Solvetix.Core.Attributes;
using Solvetix.Core.Interfaces;

namespace ALBEZO.BusinessLogic.Entities
{
	/// <summary>
	/// Payment terms: one row of TT_Terms.
	/// </summary>
	[TableMapping("TT_Terms")]
	public class Terms : Entity
	{
		private Int32 _termsID;

		#region Public Properties

		[PrimaryKeyMapping("TermsID")]
		public Int32 TermsID
		{
			get { return _termsID; }
			set { _termsID = value; }
		}

		[SimpleFieldMapping("Title")]
		public String Title { get; set; }

		#endregion

		#region GetAsDomainObject
		public IDomainObject GetAsDomainObject()
		{
			return this as IDomainObject;
		}
		#endregion

		#region ID Definition
		public override object ID
		{
			get { return _termsID; }
			// Throws unless given a boxed Int32.
			set { _termsID = (Int32)value; }
		}
		#endregion
	}
}
