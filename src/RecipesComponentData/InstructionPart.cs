/*
 * One part of a recipe step's instruction: a localized text with its colour, values put into it,
 * a prefix and suffixes with their colours, and whether a new line follows.
 */
namespace RecipesComponentData
{
    public class InstructionPart
    {
        public string LocId;
        public TextColor ColorType;
        public string Prefix;
        public string[] Suffixes = new string[0];
        public TextColor[] SuffixesColors = new TextColor[0];
        public string[] XValues = new string[0];
        public TextColor[] XValuesColors = new TextColor[0];
        public bool AddNewLine;
    }
}
