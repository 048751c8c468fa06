/// <summary>
/// Achievement grades and types, and synthesis kinds; GRADE_COUNT equals 5, the number of grades.
/// </summary>
public enum ACHIEVEMENT_GRADE { GRADE_ONE, GRADE_TWO, GRADE_THREE, GRADE_FOUR, GRADE_FIVE, GRADE_COUNT }
public enum ACHIEVEMENT_TYPE { CARPARTS, COSTUME, CHARACTER, PAINT, UPGRADE, PLAY_RACE, LEVEL, SINGLEMODE, MONEY, SOCIAL, NONE }

/// <summary>
/// NONE is 100, set apart from the other members at 0 to 2.
/// </summary>
public enum ALL_SYNTHESIS { PART, STUFF, EVOLUTION, NONE=100}            //조립, 재료합성, 진화조립
