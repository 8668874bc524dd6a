/*
 * Holds the VideoSubtitlesBehaviour on the one GUI entity allowed to carry it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GUI]
[Unique]
public class VideoSubtitlesComponent : IComponent
{
    public VideoSubtitlesBehaviour value;
}
