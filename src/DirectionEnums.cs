/// <summary>
/// Direction enums: eight neighbour directions with MaxCount (8) after them and None (9) last, four
/// simple directions, and signed horizontal and vertical axes.
/// </summary>
public enum AroundDirection
{
    Up = 0,
    RightUp = 1,
    Right = 2,
    RightDown = 3,
    Down = 4,
    LeftUp = 5,
    Left = 6,
    LeftDown = 7,
    MaxCount = 8,
    None = 9,
}

public enum Horizontal
{
    Left = -1,
    None = 0,
    Right = 1,
}

public enum SimpleDirection
{
    Up = 0,
    Down = 1,
    Right = 2,
    Left = 3,
    None = 4,
}

public enum Vertical
{
    Up = 1,
    None = 0,
    Down = -1,
}
