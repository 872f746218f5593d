namespace VelteLix
{
	/// <summary>
	/// Listener of one watched field: the object, the old value and the new value.
	/// </summary>
	public delegate void PropertyChangePointer(object target, object oldValue, object newValue);
}
