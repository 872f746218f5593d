namespace VelteLix.Dispatcher
{
	/// <summary>
	/// 事件回调方法
	/// </summary>
	public delegate void Method(Events evt);
}
