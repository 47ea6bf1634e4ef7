// Stand-in for the Forks framework's mapping and data-form attributes.
using System;

namespace Forks.EnterpriseServices
{
    /// <summary>The business (display) name of a class, interface or property.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LogicNameAttribute : Attribute
    {
        public LogicNameAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace Forks.EnterpriseServices.DataForm
{
    /// <summary>Marks a class whose properties form a data form (and, outside views, a table).</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class DFClassAttribute : Attribute
    {
        public string Adapter { get; set; }
        public string PdSource { get; set; }
        public string PdDiff { get; set; }
        public bool PrintPortrait { get; set; }
    }

    /// <summary>A caption for an instance of the class, taken from the named property.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DFCPromptAttribute : Attribute
    {
        public DFCPromptAttribute(string prompt) { Prompt = prompt; }
        public string Prompt { get; private set; }
        public string Property { get; set; }
    }

    /// <summary>The field is required: saving through a platform BL fails when it is null or empty.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DFNotEmptyAttribute : Attribute { }

    /// <summary>Texts shown for true and false.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DFBoolDisplayFormatterAttribute : Attribute
    {
        public DFBoolDisplayFormatterAttribute(string trueText, string falseText) { TrueText = trueText; FalseText = falseText; }
        public string TrueText { get; private set; }
        public string FalseText { get; private set; }
    }

    /// <summary>The DMO type id of the class a field's value is looked up in.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DFLookupTypeIDAttribute : Attribute
    {
        public DFLookupTypeIDAttribute(int typeID) { TypeID = typeID; }
        public int TypeID { get; private set; }
    }

    /// <summary>The field is edited as text of several lines.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MulLineTextAttribute : Attribute
    {
        public int Lines { get; set; }
    }

    /// <summary>The caption a data form shows for a property.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class DFPromptAttribute : Attribute
    {
        public DFPromptAttribute(string prompt) { Prompt = prompt; }
        public string Prompt { get; private set; }
    }
}

namespace Forks.EnterpriseServices.DomainObjects2
{
    /// <summary>The class is a database view whose SELECT comes from its CreateView().</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class MapToViewAttribute : Attribute { }

    /// <summary>Gives the table a class maps to when the naming rule does not.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class MapToTableAttribute : Attribute
    {
        public MapToTableAttribute(string tableName) { TableName = tableName; }
        public string TableName { get; private set; }
    }

    /// <summary>The property is a column looked up in another class through its [Join].</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReferenceToAttribute : Attribute
    {
        public ReferenceToAttribute(Type type, string field) { Type = type; Field = field; }
        public Type Type { get; private set; }
        public string Field { get; private set; }
    }

    /// <summary>Join columns (local, foreign) of a [ReferenceTo] or [OneToMany] property.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class JoinAttribute : Attribute
    {
        public JoinAttribute(string localField, string foreignField) { LocalField = localField; ForeignField = foreignField; }
        public string LocalField { get; private set; }
        public string ForeignField { get; private set; }
    }

    /// <summary>The property is a detail collection stored in the detail class's table.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OneToManyAttribute : Attribute
    {
        public OneToManyAttribute(Type detailType) { DetailType = detailType; }
        public OneToManyAttribute(Type detailType, string orderField) { DetailType = detailType; OrderField = orderField; }
        public Type DetailType { get; private set; }
        public string OrderField { get; private set; }
    }

    /// <summary>The property is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NonDmoPropertyAttribute : Attribute { }

    /// <summary>Physical column hints (length, index); the stand-in stores strings as varchar without a limit.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DbColumnAttribute : Attribute
    {
        public int Length { get; set; }
        public Forks.EnterpriseServices.DataDictionary.IndexType Index { get; set; }
    }

    /// <summary>The column holds DMO type ids (shown by the class they stand for).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DmoTypeIDFormatAttribute : Attribute { }

    /// <summary>The field identifies a row for the user (as a bill number does).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IdentifierFieldAttribute : Attribute { }

    /// <summary>Names the table a property's value is kept in.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StoredInTableAttribute : Attribute
    {
        public StoredInTableAttribute(string tableName) { TableName = tableName; }
        public string TableName { get; private set; }
    }

    /// <summary>How a property is written to XML.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XmlDomAttribute : Attribute
    {
        public string Name { get; set; }
        public bool IsFieldColumn { get; set; }
    }
}

namespace Forks.EnterpriseServices.DataDictionary
{
    /// <summary>Index kinds of a column.</summary>
    public enum IndexType { None, Index, Unique }
}

namespace Forks.EnterpriseServices.BusinessInterfaces
{
    /// <summary>Switches the operation log of a BL interface or method on or off (the stand-in keeps no log).</summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Method)]
    public class LogAttribute : Attribute
    {
        public bool Disabled { get; set; }
    }
}
