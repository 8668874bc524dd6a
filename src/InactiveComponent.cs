/*
 * Fieldless flag registered in five contexts: Game, GUI, Combat, View and World.
 */
using Entitas;

[Game]
[GUI]
[Combat]
[View]
[World]
public class InactiveComponent : IComponent {
}
