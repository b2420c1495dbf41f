/// <summary>
/// Counter kinds; MAILBOX is the only member and has the value 0.
/// </summary>
public enum KCounterType {
    MAILBOX,
}
