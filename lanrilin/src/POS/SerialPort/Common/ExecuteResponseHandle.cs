using System;

namespace POS.SerialPort.Common
{
    /// <summary> 
    /// 命令执行响应方法委托 
    /// </summary>    
    /// <param name="response">命令响应文本</param>    
    public delegate void ExecuteResponseHandle(String response);
}
