/// <summary>
/// Column types of a file written by FileWriter (the head keeps the name in lower case).
/// </summary>
public enum DataType {
    Int,
    Float,
    String,
    Bool,
    IntList,
    FloatList,
    StringList,
}
