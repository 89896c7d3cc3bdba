/// <summary>
/// The operation of one step of BigNumber.Cal.
/// </summary>
public enum BigNumberCalType
{
    Add,
    Sub,
    Mul,
    Div,
}
