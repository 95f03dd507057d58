/*
 * Each time the button is enabled, it shows the raffle-ticket count when tickets exist and the tip
 * object otherwise; the count is not refreshed while the button stays enabled.
 */
using UnityEngine;

public class UILotteryBtn : MonoBehaviour
{
    [SerializeField]
    private GameObject Tip;
    [SerializeField]
    private GameObject LotteryNum;

    void Start()
    {
        
    }

    void Update()
    {

    }

    void OnEnable()
    {
        if (RaffleTicketMgr.Instance.Ticket > 0)
        {
            LotteryNum.SetActive(true);
            Tip.SetActive(false);
            LotteryNum.GetComponentInChildren<UILabel>().text = RaffleTicketMgr.Instance.Ticket.ToString();
        }
        else
        {
            LotteryNum.SetActive(false);
            Tip.SetActive(true);
        }
    }
}
