/// <summary>
/// Asks the script for the data of the pooled list item at an index; null when there is none.
/// </summary>
public delegate object LPoolDataAction(int index);
