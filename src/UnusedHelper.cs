/*
 * Declares an empty class with no fields, methods or constructors.
 */
using System.Collections;	//ArrayList

internal class UnusedHelper
{
}
