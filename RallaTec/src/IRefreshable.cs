/// <summary>
/// Members that can be refreshed and switched active or inactive.
/// </summary>
public interface IRefreshable
{
  void Refresh();
  void SetActive(bool active);
}
