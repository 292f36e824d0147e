/*
 * Drives the pet screen through its public buttons and grid items and checks the saved pet levels,
 * currency balances and visible view objects that result. Each test begins from a fresh launch via
 * World.Start, opens the panel with World.OpenPets, and reads grid entries with World.Grid, whose
 * pet id is one-based. Paid actions with PaymentJoy.pays set only take effect after World.Frames
 * runs a frame. So every purchase check reads the state before and after that frame.
 */
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class PetTests
{
	[Fact]
	public void PetScreenOpensOnTheCurrentPetAndShowsItsView()
	{
		World.Start();
		PetPanelManager pet = World.OpenPets();
		// On a fresh launch the panel starts on pet 1.
		Assert.Equal(1, PetPanelManager.curPetID);
		UIManager.instance.HidePanel("PetPanel_W", false);
		Pet_Manager.SetPetLevel(3, 4);
		// Pet 3 is given level 4 and made current while the panel is hidden, so reopening it must
		// pick up the new current pet.
		Pet_Manager.SetCurPet(3);
		World.OpenPets();

		Assert.Equal(3, PetPanelManager.curPetID);
		// An owned current pet shows the owned view: level text on PrePet, model and go button on
		// LastPet, and the grid entry highlighted through foreGround.
		Assert.True(pet.HavePetParent.activeSelf);
		Assert.False(pet.NotHavePetParent.activeSelf);
		Assert.Equal("等级:4", pet.PrePet.petLevelText.text);
		Assert.Equal("pet_a", pet.PrePet.petLevel.spriteName);
		Assert.Equal("pet_s", pet.LastPet.petLevel.spriteName);
		Assert.True(pet.LastPet.BtnGo.activeSelf);
		Assert.Equal(1, pet.LastPet.petModelParent.childCount);
		Assert.Equal("pet3_3(Clone)", pet.LastPet.petModelParent.GetChild(0).name);
		Assert.True(World.Grid(3).foreGround.activeSelf);

		// Grid 2 is an unowned pet, so selecting it switches to the not-owned view with a money
		// price and clears pet 3's highlight.
		World.Grid(2).OnClick();
		Assert.True(pet.NotHavePetParent.activeSelf);
		Assert.True(pet.MoneyHint[0].activeSelf);
		Assert.Equal("10元购买", pet.MoneyHint[0].GetComponent<UILabel>().text);
		Assert.False(World.Grid(3).foreGround.activeSelf);
		// Grid 6 is an unowned pet priced in coins, so the currency hint shows its 6000 price and
		// one preview model is placed.
		World.Grid(6).OnClick();
		Assert.True(pet.CurryHint[0].activeSelf);
		Assert.Equal("6000", pet.CurryCount[0].text);
		Assert.Equal(1, pet.notPetModelParent.childCount);
	}

	[Fact]
	public void BuyPetWithCoinsOrAfterTheCoinPack()
	{
		World.Start();
		PetPanelManager pet = World.OpenPets();
		// After 2500 coins are added, buying pet 1 leaves 500 and sets its level to 1.
		GameRecordUtil.AddCurrency(UICurrencyType.Coin, 2500, UICurrencyType.Coin);
		pet.BtnBuyPet();
		Assert.Equal(1, Pet_Manager.GetPetLevel(1));
		Assert.Equal(500, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
		Assert.True(pet.HavePetParent.activeSelf);

		World.Grid(6).OnClick();
		PaymentJoy.pays = true;
		pet.BtnBuyPet();
		// Right after the press the level is still 0; the payment outcome is applied only on the
		// next frame.
		Assert.Equal(0, Pet_Manager.GetPetLevel(6));
		World.Frames(1);
		Assert.Equal(1, Pet_Manager.GetPetLevel(6));
		// Traced: the 500 left from the first purchase, plus the 10000 from the pack, minus pet
		// 6's 6000 price, gives 4500, which the coin label must also show.
		Assert.Equal(500 + 10000 - 6000, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
		Assert.Equal("4500", pet.showCoinUI.text);
	}

	[Fact]
	public void BuyBillingPetThroughThePayment()
	{
		World.Start();
		PetPanelManager pet = World.OpenPets();
		World.Grid(2).OnClick();
		pet.notPetName.text = string.Empty;
		// Without PaymentJoy.pays the payment does not complete: the level stays 0, yet the view
		// is redrawn, which refills the emptied name label.
		pet.BtnBuyPet();
		World.Frames(1);
		Assert.Equal(0, Pet_Manager.GetPetLevel(2));
		Assert.Equal("小恶魔", pet.notPetName.text);

		PaymentJoy.pays = true;
		pet.BtnBuyPet();
		World.Frames(1);
		Assert.Equal(1, Pet_Manager.GetPetLevel(2));
		Assert.True(pet.HavePetParent.activeSelf);
	}

	[Fact]
	public void LevelUpWithCoinsOrAfterTheCoinPackUntilMax()
	{
		World.Start();
		Pet_Manager.SetPetLevel(1, 1);
		GameRecordUtil.AddCurrency(UICurrencyType.Coin, 2000, UICurrencyType.Coin);
		PetPanelManager pet = World.OpenPets();
		// With exactly 2000 coins the level-up from 1 to 2 spends every coin and raises the
		// success tip.
		pet.BtnLevelUpPet();
		Assert.Equal(2, Pet_Manager.GetPetLevel(1));
		Assert.Equal(0, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
		Assert.Contains("升级宠物成功", World.Tips());

		PaymentJoy.pays = true;
		// With no coins left, the press goes through the pack payment; one frame later the pet is
		// at level 3 with 8000 coins.
		pet.BtnLevelUpPet();
		World.Frames(1);
		Assert.Equal(3, Pet_Manager.GetPetLevel(1));
		Assert.Equal(8000, GameRecordUtil.GetCurrency(UICurrencyType.Coin));

		Pet_Manager.SetPetLevel(1, Pet_Manager.PetMaxLevel);
		// At the maximum level the press only shows the max-level tip and spends nothing.
		pet.BtnLevelUpPet();
		Assert.Contains("宠物已满级", World.Tips());
		Assert.Equal(8000, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
	}

	[Fact]
	public void OneKeyMaxLevelWithDiamondsOrAfterTheDiamondPack()
	{
		World.Start();
		Pet_Manager.SetPetLevel(1, 1);
		Pet_Manager.SetPetLevel(2, 1);
		GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 100, UICurrencyType.Diamond);
		PetPanelManager pet = World.OpenPets();
		// The 100 diamonds are enough to take pet 1 straight to the maximum level, after which the
		// level-up controls are hidden.
		pet.BtnOneKeyLevel();
		Assert.Equal(Pet_Manager.PetMaxLevel, Pet_Manager.GetPetLevel(1));
		Assert.False(pet.LastPet.BtnGo.activeSelf);
		Assert.True(pet.LastPet.petBg.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(pet.PrePet.petGo.activeSelf);

		World.Grid(2).OnClick();
		PaymentJoy.pays = true;
		// The first upgrade left 0 diamonds, so this press goes through the diamond pack. Nothing
		// changes until the next frame, which brings pet 2 to max with 20 diamonds left.
		pet.BtnOneKeyLevel();
		Assert.Equal(1, Pet_Manager.GetPetLevel(2));
		Assert.Equal(0, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
		World.Frames(1);
		Assert.Equal(Pet_Manager.PetMaxLevel, Pet_Manager.GetPetLevel(2));
		Assert.Equal(20, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
	}

	[Fact]
	public void PetScreenButtons()
	{
		World.Start();
		UIManager.instance.Back2MainUI("Role_Panel");
		PetPanelManager pet = World.OpenPets();
		pet.SetPetFight();
		Assert.Equal(0, Pet_Manager.GetCurPet());

		// Each 20-frame wait lets the list slide finish: right moves it to x -550 and left brings
		// it back to -230.
		pet.OnClickRight();
		World.Frames(20);
		Assert.Equal(-550f, pet.PetListGo.transform.localPosition.x, 0);
		pet.OnClickLeft();
		World.Frames(20);
		Assert.Equal(-230f, pet.PetListGo.transform.localPosition.x, 0);

		pet.BtnBuyCoin();
		World.Frames(1);
		pet.BtnBuyDia();
		World.Frames(1);
		// World.Start makes the console the log, so the two charge calls are checked by their
		// logged lines.
		Assert.Contains("PaymentJoy.doCharge 1", World.Log.ToString());
		Assert.Contains("PaymentJoy.doCharge 2", World.Log.ToString());

		pet.BtnAllPet();
		Assert.True(World.Open("GiftBagPanel"));
		PaymentJoy.pays = true;
		GiftBagPanel.self.OnBuy();
		World.Frames(1);
		Assert.True(Pet_Manager.IsGetAllPet());
		// Buying the all-pets gift bag also sets the PetGift record and hides the all-pets button.
		Assert.Equal(1, GameRecordUtil.GetInt("PetGift"));
		Assert.False(pet.btnAllPet.activeSelf);
		pet.SetPetFight();
		Assert.Equal(1, Pet_Manager.GetCurPet());

		UIManager.instance.ShowPanel("HintPanel", 0, true);
		// While HintPanel is shown, Escape leaves the gift bag open; once it is hidden, each
		// Escape closes one panel. The last close returns to Role_Panel and PublicMenuPanel, as
		// set up by Back2MainUI.
		World.Key(KeyCode.Escape);
		Assert.True(World.Open("GiftBagPanel"));
		UIManager.instance.HidePanel("HintPanel", false);
		World.Key(KeyCode.Escape);
		Assert.False(World.Open("GiftBagPanel"));
		Assert.True(World.Open("PetPanel_W"));
		World.Key(KeyCode.Escape);
		Assert.False(World.Open("PetPanel_W"));
		Assert.True(World.Open("Role_Panel") && World.Open("PublicMenuPanel"));

		UIManager.instance.HidePanel("PublicMenuPanel", false);
		PetPanelManager.IsFromGame = true;
		// With IsFromGame set, going back hides the pet panel without reopening PublicMenuPanel
		// and clears the flag.
		World.OpenPets().BtnBack();
		Assert.False(World.Open("PetPanel_W") || World.Open("PublicMenuPanel") || PetPanelManager.IsFromGame);
	}
}
