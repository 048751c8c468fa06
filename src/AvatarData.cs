/*
 * Lists avatar classes and character part kinds.
 */
using UnityEngine;

/// <summary>
/// Starts at 1, so the default zero value matches no class.
/// </summary>
public enum BMAvatarClass { RIO=1, VANILLA, TOTO, DISNEY, END }

public enum BMCharacterPartsType {
    HAT, TOP, PANTS, GLOVES, SHOES, SKIN, EYE_COLOR, HAIR_COLOR, EYES, HAIR, MOUTH, FACE, END
}
