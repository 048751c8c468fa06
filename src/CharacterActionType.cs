/// <summary>
/// Sixteen members numbered implicitly from 0, from Stand as 0 to StandW as 15, with no closing
/// count member.
/// </summary>
public enum CharacterActionType
{
	Stand, 
	walk, 
	run, 
	jump, 
	sit, 
	sleep, 
	Talk1, 
	Indifferent1, 
	Surprise1, 
	Applause1, 
	Greeting1, 
	Love1, 
	Angry1, 
	Sad1, 
	Happy1, 
	StandW
}
