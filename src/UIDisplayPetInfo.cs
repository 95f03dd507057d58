/*
 * Fills the pet detail panel and handles buying a pet. OnEnable picks the player's current pet.
 * Both ChangePet overloads switch PetManager to a given id and redraw the panel. Show writes fixed
 * name, type and skill text for ids 1 to 3 and toggles between the buy and owned buttons. The
 * worth field is set only when Show runs for a pet that is not owned, and BuyPet reads it, so Show
 * must run for the shown pet before a purchase.
 */
using UnityEngine;
using Game.UI;

public class UIDisplayPetInfo : MonoBehaviour
{
    public UISprite name2;
    public UILabel name1;
    public UILabel type;
    public UILabel skill;
    public GameObject[] PetBtns;
    public UISprite payIcon;
    public UILabel payLabel;
    private WorthInfo worth;
    private int id;
    private bool petGuide = false;
    public UISelectPetModels uiSelectPetModels;
    void OnEnable()
    {
        // A CurPetIndex of -1 falls back to 0, which the check below turns into 1, so id is never
        // 0 after OnEnable.
        PetManager.Instance.ShowPetIndex = PetManager.Instance.CurPetIndex != -1 ? PetManager.Instance.CurPetIndex : 0;
        id = PetManager.Instance.ShowPetIndex;
        if (id == 0)
        {
            id = 1;
            PetManager.Instance.ShowPetIndex = id;
        }
        Show();

    }
    void Update()
    {

    }
    public void ChangePet(GameObject index)//左右切換寵物
    {
        Debugger.Log("ChangePet");
        // int.Parse throws if the name is not an integer string.
        id = int.Parse(index.name);
        PetManager.Instance.SwitchPet(id);
        Show();
    }
    //點消息轉跳切換寵物
    public void ChangePet(int index)//左右切換寵物
    {
        id = index;
        PetManager.Instance.SwitchPet(id);
        Show();
    }

    public void BuyPet()//沒購買寵物的情況選擇購買
    {
        BasePrice price = BasePrice.Create(
            worth.type == WorthType.Gold ?
                PriceType.GOLD : PriceType.JEWEL,
            worth.count);
        ExpendMgr.instance.Buy("Pet", price, delegate (bool success)
        {
            if (success)
            {
                // The pet bought is read from PetManager's ShowPetIndex when the purchase
                // succeeds, and Show then reruns so the owned button replaces the buy button.
                int petIndex = PetManager.Instance.ShowPetIndex;
                PetManager.Instance.BuyPet(petIndex);
                uiSelectPetModels.ReFreshCheck();
                Show();

                uiSelectPetModels.playUnlockAniamtion(petIndex);

            }
        }, false);
    }

    public void OnClick()
    {
        Temp(yes =>
        {
            if (yes)
            {
                Debug.Log("papapa success");
            }
        });
    }
    public void Temp(System.Action<bool> cb)
    {
    }
    public void Show()
    {
        // Ids other than 1, 2 or 3 leave the three text labels unchanged.
        if (id == 1)
        {
            name1.text = "穿山甲";
            type.text = "类型：得分宠";
            skill.text = "技能：积分加成20%";
        }
        else if (id == 2)
        {
            name1.text = "花仙子";
            type.text = "类型：保护宠";
            skill.text = "技能：能助葫芦娃免费复活一次";
        }
        else if (id == 3)
        {

            name1.text = "小刺猬";
            type.text = "类型：金币宠";
            skill.text = "技能：游戏中每隔30秒刷一包糖果";

        }


        // PetBtns[0] is shown for pets that are not owned and PetBtns[1] for owned ones, so the
        // array needs at least two entries.
        if (PetManager.Instance.isOwnPet(id, 1))
        {
            Debug.Log("is own");

            PetBtns[0].SetActive(false);
            PetBtns[1].SetActive(true);

        }
        else
        {
            Debug.Log("is not own");
            worth = PetManager.Instance.GetPetInfoIgnoreOwn(id, 1).worth;
            if (worth.type == WorthType.Jewel)
            {
                payIcon.spriteName = "lianhua";
            }
            else
            {
                payIcon.spriteName = "jinbi";
            }
            payIcon.MakePixelPerfect();
            payLabel.text = worth.count.ToString();
            PetBtns[0].SetActive(true);
            PetBtns[1].SetActive(false);

        }
    }
}
