/// <summary>
/// Stack of audio settings whose Clear pops entries until none remain.
/// </summary>
public class AudioStack : CustomStack<ProjectStar.AudioSettings>
{
    public void Clear() 
    {
        while(Count > 0) 
        {
            Pop();
        }
    }
}
