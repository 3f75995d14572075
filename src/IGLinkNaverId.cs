/// <summary>
/// Naver ID sign-in contract: init, login, logout, state check and profile request.
/// </summary>
public interface IGLinkNaverId
{
    void init(string clientId, string clientSecret);

    void login();

    void logout();

    bool isLogin();
    
    void getProfile();
}
