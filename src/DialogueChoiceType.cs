/// <summary>
/// Four dialogue choice slots whose values 0 to 3 match the digits in their names.
/// </summary>
public enum DialogueChoiceType
{
    Choice_0,
    Choice_1,
    Choice_2,
    Choice_3,
}
