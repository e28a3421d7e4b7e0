/// <summary>
/// Typed shop-table row, filled by StaticData from DataTools getters.
/// </summary>
public class ShopInfo
{
    public int id;
    public float buyGoldsNum;
    public float freeGoldsNum;
    public int buyGoldsPrice;
    public int buyDiamsNum;
    public int freeDiamsNum;
    public int buyDiamsPrice;
}
