using System.Windows.Forms;

namespace lanrilin.Files
{
    /// <summary>
    /// Success is implicitly 0, while cancel and failure take negative values.
    /// </summary>
    public enum EDownLoadState
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = -1,
        /// <summary>
        /// 失败
        /// </summary>
        Failed = -2



    };
}
