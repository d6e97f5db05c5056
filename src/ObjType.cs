/// <summary>
/// Kind of a scene object. Serialized by index, so new kinds go at the end.
/// </summary>
public enum ObjType
{
    food,
    human,
    other,
    other_2,
    clothes,
    seed,
    model,
    ground,
    cliff,
    container,
    DontComeIn,
    animals,
    dinosaur
}
