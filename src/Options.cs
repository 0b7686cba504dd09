/// <summary>
/// The kind of listing a code tab shows; the last argument of CommandHub.AddNode. The listings
/// (ListingWriter, raw method view) pass 1.
/// </summary>
internal enum Options
{
    None = 0,
    Listing = 1,
    Text = 2,
    Deferred = 3
}
