namespace MyTool.UnityComponents
{
    /// <summary>
    /// 可点击的UI组件
    /// </summary>
    public interface IUIClickable
    {
    }
}
