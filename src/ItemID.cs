/// <summary>
/// Item ids; lowercase coin and diamond alias Coin and Diamond.
/// </summary>
public enum ItemID
{
    Invalid = 0,
    Coin = 1,
    coin = Coin,
    Diamond = 2,
    diamond = Diamond,
    MaxPass = 3
}
