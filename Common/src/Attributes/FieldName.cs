using System;

namespace Common.Attributes
{
    /// <summary>
    /// Allow to get name as it is in json service
    /// </summary>
    [AttributeUsage(validOn: AttributeTargets.Property,
    Inherited = false,
    AllowMultiple = false)]
    public class FieldName : Attribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of json property</param>
        public FieldName(string name)
        {
            // The name is kept as given, with no check for null or empty.
            Name = name;
        }

        /// <summary>
        /// Name property
        /// </summary>
        public string Name { get; set; }
    }
}
