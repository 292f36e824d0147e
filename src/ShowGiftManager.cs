/// <summary>
/// Offers the gift of a page.
/// </summary>
public class ShowGiftManager
{
	public static void ShowGift(string page)
	{
		WDebug.WLog("弹出礼包:" + page);
		UIManager.instance.ShowPanel("GiftBagPanel", 1000);
		GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
	}
}
