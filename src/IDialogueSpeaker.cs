/// <summary>
/// Marks a behaviour that can speak in a dialogue; its dialogue entity is looked up by it.
/// </summary>
public interface IDialogueSpeaker
{
}
