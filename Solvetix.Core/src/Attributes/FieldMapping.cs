using System;
using Solvetix.Core;


namespace Solvetix.Core.Attributes
{
    /// <summary>
    /// Marks a property as bound to a table column. Inherited = false means an override in a
    /// derived class has to carry its own mapping attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class FieldMapping : System.Attribute
    {
        #region Properties
        public string FieldName
        {
            get {return _field;}
        }
        public bool IsPrimaryKey
        {
            get {return _isPK;}
        }
        public bool IsReadonly
        {
            get { return _isReadonly; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// strField is kept as given, with no check for null or empty. isPK and isReadonly are
        /// independent flags, but the subclasses below set at most one of them.
        /// </summary>
        public FieldMapping(string strField, bool isPK, bool isReadonly)
        {
            _field = strField;
            _isPK = isPK;
            _isReadonly = isReadonly;
        }
        #endregion

        #region Fields

        private string _field;
        private bool _isPK;
        private bool _isReadonly;
        #endregion
    }
       
    /// <summary>
    /// A primary-key column: IsPrimaryKey is true and IsReadonly is false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class PrimaryKeyMapping : FieldMapping
    {
        public PrimaryKeyMapping(string strField) : base(strField, true, false) {}
    }

    /// <summary>
    /// An ordinary column with both flags false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class SimpleFieldMapping : FieldMapping
    {
        public SimpleFieldMapping(string strField) : base(strField, false, false) {}
    }

    /// <summary>
    /// A read-only column: IsReadonly is true and IsPrimaryKey is false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public class ReadonlyFieldMapping : FieldMapping
    {
        public ReadonlyFieldMapping(string strField) : base(strField, false, true) {}
    }

    /// <summary>
    /// Describes the foreign key for a child object on a property. Both string properties start
    /// empty rather than null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyMapping : System.Attribute
    {
        /// <summary>
        /// способ загрузки дочернего объекта
        /// </summary>
        public enum LoaderTypeEnum {Unspecified, LazyLoad, GreedyLoad }

        /// <summary>
        /// Создает объект ForeignKeyMapping
        /// </summary>
        /// <param name="fkName">имя внешнего ключа</param>
        /// <param name="refTable">ссылочная таблица</param>
        /// <param name="loaderType">способ загрузки</param>
        public ForeignKeyMapping(string fkName, string refTable, LoaderTypeEnum loaderType)
            : this()
        {
            // loaderType is taken but never stored, so this constructor leaves the loader null.
            _fkName = fkName;
            _fkTable = refTable;
        }

        /// <summary>
        /// Создает объект ForeignKeyMapping с указанием стратеги загрузки дочернего объекта.
        /// Этот конструктор более гибкий - можно задать произвольную стратегию загрузки.
        /// Параметр <em>loader</em> задает стратегию загрузки дочернего объекта.
        /// </summary>
        public ForeignKeyMapping(string fkName, string refTable, Interfaces.ILoaderStrategy loader) 
            : this(fkName, refTable, LoaderTypeEnum.Unspecified)
        {
            // Runs after the chained constructors, so this loader is the only one the attribute
            // ends up holding.
            _loader = loader;
        }
        ///<summary>
        ///Конструктор по умолчанию
        ///</summary>
        public ForeignKeyMapping()
        {
            _loader = null;
            _fkTable = string.Empty;
            _fkName = string.Empty;
        }

        ///<summary>
        ///    Поле _fkName содержит имя внешнего ключа
        ///</summary>
        private string _fkName;

        public string FKName
        {
            set { _fkName = value; }

            get { return _fkName; }
        }

        /// <summary>
        /// Содержит имя таблицы, ссылочной для загружаемого дочернего объекта
        /// </summary>
        public string RefTable
        {
         set { _fkTable = value;}
         get { return _fkTable; }
        }

        /// <summary>
        /// Содержит имя таблицы, ссылочной для загружаемого дочернего объекта
        /// </summary>
        private string _fkTable;

        /// <summary>
        /// Стратегия загрузки дочернего объекта
        /// </summary>
        private Interfaces.ILoaderStrategy _loader;
    }
}
