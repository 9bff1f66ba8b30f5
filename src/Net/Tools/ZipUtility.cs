/// <summary>
/// Pairs two public integer fields, len and val, with no behaviour.
/// </summary>
class BitString
{
	public int len;
	public int val;
}
