public class K_ResourcesManager
{
    //預先載入資源 (目前沒有需要預先載入的資源)
    public static void Initial()
    {
    }
}
