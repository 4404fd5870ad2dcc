#pragma warning disable 1591

namespace ALBEZO.Plugins.Synchronization.EPSynchronizer.SharedServices
{
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// DataType
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    public enum DataType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Integer = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        String = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HtmlText = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Date = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bool = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Decimal = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MultilineText = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Password = 7,
    }
    
    /// <summary>
    /// FieldAccessType
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="FieldAccessType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum FieldAccessType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReadOnly = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mandatory = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optional = 2,
    }
    
    /// <summary>
    /// ReferenceType
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferenceType", Namespace="http://schemas.datacontract.org/2004/07/RenmeVio.Framework.Common")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum ReferenceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Mandatory = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Optional = 1,
    }
}

#pragma warning restore 1591
