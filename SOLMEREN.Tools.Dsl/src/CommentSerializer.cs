/*
 * Inherits all serialization behaviour from CommentSerializerBase, adding only a public
 * parameterless constructor.
 */
namespace SOLMEREN.Tools.Dsl
{
    public class CommentSerializer : CommentSerializerBase
    {
        public CommentSerializer()
        {
        }
    }
}
