/*
 * Shared base that stores the ISerializer derived file systems use to convert data.
 */
namespace Gardaro.Framework.FileSystem {
    public abstract class BaseFileSystem {

        protected ISerializer serializer;

        public BaseFileSystem(ISerializer serializer) {
            this.serializer = serializer;
        }
    }
}
