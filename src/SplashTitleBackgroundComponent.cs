/*
 * Holds the TitleBackgroundReference on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class SplashTitleBackgroundComponent : IComponent
{
    public TitleBackgroundReference value;
}
