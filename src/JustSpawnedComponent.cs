using Entitas;

// use this to skip Monster Spawn SM
[Game]
public class JustSpawnedComponent : IComponent { }
