/*
 * An attribute that takes a Type argument but never stores it, so it carries no information beyond
 * being present on a method.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
