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
    public class DFClassAttribute : Attribute { }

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
    [AttributeUsage(AttributeTargets.Property)]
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
}
