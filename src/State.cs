/// <summary>
/// Base of a state of an owner of type T (Event_Globle).
/// </summary>
public class State<T>
{
}
