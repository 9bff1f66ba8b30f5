using System;
using System.Text;

/// <summary>
/// A StringBuilder taken from a one-item cache and given back when disposed, for short-lived strings.
/// </summary>
public class StringBuilderCache : IDisposable
{
	private static StringBuilder cached;

	private StringBuilder builder;

	public StringBuilderCache()
	{
		builder = cached;
		cached = null;
		if (builder == null)
		{
			builder = new StringBuilder();
		}
		builder.Length = 0;
	}

	public StringBuilderCache Append(string value)
	{
		builder.Append(value);
		return this;
	}

	public override string ToString()
	{
		return builder.ToString();
	}

	public void Dispose()
	{
		if (builder != null)
		{
			builder.Length = 0;
			cached = builder;
			builder = null;
		}
	}
}
