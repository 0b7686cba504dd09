using System.Collections;

/// <summary>
/// Static decode state shared by all callers.
/// </summary>
internal class DecodeState
{
  #region internal
  internal static int pendingCount;
  internal static int resolvedCount;
  #endregion

  #region private
  private static ArrayList pendingItems = new ArrayList ();
  private static ArrayList resolvedItems = new ArrayList ();
  private static DataType current;
  #endregion
}
