/// <summary>
/// Two character genders, with MALE as the zero default.
/// </summary>
public enum CharacterGender
{
    MALE,
    FEMALE,
}
