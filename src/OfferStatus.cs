/// <summary>
/// Offer states, each mapped by JsonValue to the lowercase string used in serialized data.
/// </summary>
public enum OfferStatus {
    [JsonValue("created")]
    Created,
    [JsonValue("accepted")]
    Accepted,
    [JsonValue("done")]
    Done,
    [JsonValue("finished")]
    Finished,
}
