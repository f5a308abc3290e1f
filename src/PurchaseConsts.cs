/// <summary>
/// Declares two parameterless callback delegate types and PurchaseConsts, which holds the product
/// id strings for four in-app purchases.
/// </summary>
public delegate void LoadingLevelDelegate();
public delegate void PauseMenuDelegate();
public static class PurchaseConsts
{
    public const string FirstTierBuy = "meteormania.firsttierbuy1";
    public const string SecondTierBuy = "meteormania.secondtierbuy1";
    public const string ThirdTierBuy = "meteormania.thirdtierbuy";
    public const string Doubler = "meteormania.doublerpaid";
}
