/*
 * Data-free flag component registered in both the Combat and Game contexts.
 */
using DG.Tweening;
using Entitas;

[Combat, Game]
public class EnemyAllegianceComponent : IComponent
{
}
