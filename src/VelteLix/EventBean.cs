namespace VelteLix
{
    /// <summary>
    /// 事件bean
    /// </summary>
    public class EventBean
    {
        /// <summary>
        /// 事件
        /// </summary>
        public Events events;

        /// <summary>
        /// 方法
        /// </summary>
        public Dispatcher.Method method;
    }
}
