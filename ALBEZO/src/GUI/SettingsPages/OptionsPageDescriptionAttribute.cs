namespace ALBEZO.GUI.SettingsPages
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Options page description attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class OptionsPageDescriptionAttribute : Attribute
    {
        #region Variables

        /// <summary>
        /// Category name
        /// </summary>
        private string _categoryPageName;

        /// <summary>
        /// Page name
        /// </summary>
        private string _pageName;

        /// <summary>
        /// Tag
        /// </summary>
        private string _pageTag;

        #endregion
        #region C'Tors

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="categoryPageName">Category name</param>
        /// <param name="pageName">Page name</param>
        /// <param name="pageTag">Tag</param>
        public OptionsPageDescriptionAttribute(string categoryPageName, string pageName, string pageTag)
        {
            // Values are stored as given, with no check for null or empty. Where the attribute is
            // applied, each argument must be a compile-time constant string or null.
            this.CategoryPageName = categoryPageName;
            this.PageName = pageName;
            this.PageTag = pageTag;
        }

        #endregion
        #region Properties

        /// <summary>
        /// Group name
        /// </summary>
        public string CategoryPageName
        {
            get { return this._categoryPageName; }
            // Public setters allow named arguments in the attribute usage; these are assigned
            // after the constructor runs, so they override its value.
            set { this._categoryPageName = value; }
        }

        /// <summary>
        /// Page name
        /// </summary>
        public string PageName
        {
            get { return this._pageName; }
            set { this._pageName = value; }
        }

        /// <summary>
        /// Page tag
        /// </summary>
        public string PageTag
        {
            // The attribute is not inherited, so a derived page class needs its own attribute to
            // be described.
            get { return this._pageTag; }
            set { this._pageTag = value; }
        }

        #endregion
    }
}
