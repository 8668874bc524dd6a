using Entitas;

//Handler in GamePlugin will auto-destroy a thing when time is exceeded by elapsed
public class LifetimeComponent : IComponent {
    /// <summary>
    /// The entity is destroyed once elapsed exceeds value; for example value 2 is removed after 2
    /// s.
    /// </summary>
    public float value; //max lifetime to be alive for
    public float elapsed; //how long has it been since creation
}
