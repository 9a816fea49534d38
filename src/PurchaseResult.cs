/// <summary>
/// Outcome of a purchase attempt: success or failure.
/// </summary>
public enum PurchaseResult { SUCCESS, FAIL }
