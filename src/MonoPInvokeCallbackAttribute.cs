/*
 * Attribute taking a Type argument; the constructor discards it, leaving only metadata.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute {

	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
