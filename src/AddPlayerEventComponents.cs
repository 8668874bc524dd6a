/*
 * Flag and unique components signalling player add and remove prompts; the unique remove prompt
 * also records the initiating player's ID.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

public class PromptAddPlayerEventComponent : IComponent
{
}

[Game, Unique]
public class PromptRemovePlayerEventComponent : IComponent
{
    public int initiatorPlayerID;
}

public class StopAddPlayerEventComponent : IComponent
{
}

[Game, Unique]
public class AddPlayerEventComponent : IComponent
{
}

[Game, Unique]
public class RemovePlayerEventComponent : IComponent
{
}
