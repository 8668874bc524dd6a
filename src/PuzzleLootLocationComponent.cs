/*
 * PuzzleLootLocation keyed by PuzzleAnswerData, so one entity per answer data.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PuzzleLootLocationComponent : IComponent {
  public PuzzleLootLocation value;

  [PrimaryEntityIndex]
  public PuzzleAnswerData answerData;
}
