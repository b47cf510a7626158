namespace SOLMEREN.Tools.Dsl
{
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;

    /// <summary>
    /// The DomainClassXmlSerializer for the ClassShape class.
    /// </summary>
    public class ClassShapeSerializer : ClassShapeSerializerBase
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ClassShapeSerializer"/>.
        /// </summary>
        public ClassShapeSerializer()
        {
        }
    }
}
