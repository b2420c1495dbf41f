/*
 * Hooks that a platform integration supplies for startup, login, logout, account switching,
 * charging, escape-key handling and back-to-login behaviour. Many members are bool queries that
 * report which features or buttons exist.
 */
using UnityEngine;

public interface IThirdSDK
{
    void UpdateProgramDo();
    bool ExitGameOnNeedToUpdateProgram();
    void PressEscDo();
    bool UseDefaultEscProc();
    void StartUpInit();
    bool NeedShowCompanyLogo();
    bool HaveAccountSys();
    void OpenLoginMenu(KLoginManager loginManager);
    void LogoutAccount();
    void UpdateUmengPay(int um_rmb_num, int um_gold_num);
    void SwitchAccount();
    bool HaveRefreshGoldButton();
    /// <summary>
    /// Both charge calls return a bool and receive the clicked collider object along with the
    /// charge type and trade id.
    /// </summary>
    bool ChargeGold(int chargeType, int tradeID, GameObject colliderObj);
    bool ChargeMonthlyCard(int chargeType, int tradeID, GameObject colliderObj);
    string GetBackToLoginButtonText();
    void BackToLoginDo();
    bool CanPurchase();
    bool haveForumButton();
    bool HalfHourBackToLogin();
    bool HaveBackToLoginButton();
}
