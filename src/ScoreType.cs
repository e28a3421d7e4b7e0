/// <summary>
/// Pickup kinds. Coin is 0 and Fuel is 1, so appending keeps stored or serialized values valid.
/// </summary>
public enum ScoreType
{
    //金币
    Coin,
    //油料
    Fuel,
}
