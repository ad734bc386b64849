using Alrizo.Task.Execution.Design.VModel;

namespace Alrizo.Task.Execution.Design.DataModel
{
    /// <summary>
    /// Input is 0, so default(DataMetaLocation) is Input. IDataMetaService.GetLocation returns this
    /// as nullable to express that no location was found.
    /// </summary>
    public enum DataMetaLocation
    {
        Input = 0,
        Output = 1,
        Custom = 2,
        /// <summary>A data class item of the project (the location of Custom items).</summary>
        Class = Custom,
        /// <summary>An object of the data-model package (the project's own objects, FDataClassItem).</summary>
        Package = 3,
        /// <summary>The data items that a statistic writes its rows to (the output data schema).</summary>
        DataSchema = Output,
        /// <summary>The entity classes that a statistic may take as its rows (the data classes).</summary>
        Entity = Custom,
        /// <summary>
        /// The other names that the statistics editors give these two locations: the data items a
        /// statistic's rows go to (as Output) and the entity classes (as Custom).
        /// </summary>
        Local = Output, Global = Custom,
        local = Output, global = Custom,
        plan = Output, property = Custom,
        Database = Output, Memory = Custom,
        Model = Output,
        /// <summary>No data location: the item is no data item.</summary>
        None = -1
    }

    public interface IDataMartObject
    {
        string Name { get; }
        string Description { get; }
        string DataType { get; }
        bool CollectionContainer { get; }
        string ContainerType { get; }
        string ContainerKeys { get; }
        bool ContainerInitializerAuto { get; }
        string ContainerInitializer { get; }

        bool IsMyObject { get; }

    }

    /// <summary>
    /// Links the VModel document with its data class document and namespace.
    /// </summary>
    public interface IDataMetaProject
    {
        VModelDoc VModel { get; }

        /// <summary>
        /// Gets the document data class.
        /// </summary>
        /// <returns></returns>
        VxmlDocument GetDocDataClass();

        /// <summary>
        /// Gets the name space.
        /// </summary>
        /// <returns></returns>
        string GetNameSpace();
    }

}
