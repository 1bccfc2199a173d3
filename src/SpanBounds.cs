/// <summary>
/// Holds an anchor and a range whose length is EndValue minus StartValue.
/// </summary>
internal class SpanBounds
{
    public int Anchor;
    public int StartValue;
    public int EndValue;

    public int GetSpanLength()
    {
        return EndValue - StartValue;
    }

    public SpanBounds()
    {
    }
}
