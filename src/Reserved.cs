/*
 * An empty class with only a public parameterless constructor and no state.
 */
using System.Runtime.ExceptionServices;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;

internal class Reserved
{
  public Reserved()
  {
  }
}
