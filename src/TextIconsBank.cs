/*
 * The inline icons that the interface's texts use.
 */
using LanleTix;

public class TextIconsBank : Singleton<TextIconsBank>
{
    public string textIconArrow;
}
