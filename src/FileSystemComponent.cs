/*
 * Unique framework component storing the one shared IFileSystem instance.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro.Framework.FileSystem;

[Framework]
[Unique]
public class FileSystemComponent : IComponent
{
    public IFileSystem value;
}
