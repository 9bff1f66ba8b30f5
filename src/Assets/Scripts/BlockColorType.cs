/*
 * Wraps a BLOCK_COLOR value and converts it to and from BlockData.BlockCategory and an upper-case
 * name string. The five real colours map one-to-one in both directions, but the fallbacks differ
 * per method: an unknown category gives null, an unknown colour gives NONE or BlockNone, and an
 * unknown name gives NONE. colorToName builds a temporary wrapper only to reuse the name getter.
 */
using System;

public class BlockColorType
{
    /// <summary>
    /// Explicit values 0 to 5 keep each colour's numeric value fixed even if members are reordered.
    /// </summary>
    public enum BLOCK_COLOR
    {
        PURPLE  = 0,
        GREEN   = 1,
        RED     = 2,
        BLUE    = 3,
        YELLOW  = 4,
        NONE    = 5
    }
    public BLOCK_COLOR  color;
    public BlockColorType( BLOCK_COLOR color_ ){
        color = color_;
    }

    //定义颜色对应名称
    private static string  PURPLE_TEXT  = "PURPLE";
    private static string  GREEN_TEXT   = "GREEN";
    private static string  RED_TEXT     = "RED";
    private static string  BLUE_TEXT    = "BLUE";
    private static string  YELLOW_TEXT  = "YELLOW";
    private static string  NONE_TEXT    = "NONE";

    //BlockCategory对应成颜色类型
    public static BlockColorType blockCategoryToBlockColorType(BlockData.BlockCategory blockCategory) {
        // Any category other than the five colours yields null rather than a wrapper holding NONE.
        switch (blockCategory) {
            case BlockData.BlockCategory.BlockPurple:
                return new BlockColorType(BlockColorType.BLOCK_COLOR.PURPLE);
            case BlockData.BlockCategory.BlockRed:
                return new BlockColorType(BlockColorType.BLOCK_COLOR.RED);
            case BlockData.BlockCategory.BlockGreen:
                return new BlockColorType(BlockColorType.BLOCK_COLOR.GREEN);
            case BlockData.BlockCategory.BlockBlue:
                return new BlockColorType(BlockColorType.BLOCK_COLOR.BLUE);
            case BlockData.BlockCategory.BlockYellow:
                return new BlockColorType(BlockColorType.BLOCK_COLOR.YELLOW);
            default:
                return null;
        }
    }

    /*-------方法：将颜色转化成对应文本组----------*/
    public static string colorToName(BLOCK_COLOR color) {
        BlockColorType colorType = new BlockColorType(color);
        return colorType.name;
    }
    //颜色对应的名称
    public string name {
        // Any value outside the five colours, NONE included, reads as "NONE".
        get {
            switch (color) {
                case BLOCK_COLOR.PURPLE:
                    return PURPLE_TEXT;
                case BLOCK_COLOR.RED:
                    return RED_TEXT;
                case BLOCK_COLOR.GREEN:
                    return GREEN_TEXT;
                case BLOCK_COLOR.BLUE:
                    return BLUE_TEXT;
                case BLOCK_COLOR.YELLOW:
                    return YELLOW_TEXT;
                default:
                    return NONE_TEXT;
            }
        }
    }
    /*-------方法：将文本组转化成对应颜色----------*/
    public static BLOCK_COLOR nameToColor(string name) {
        // Matching is exact and case-sensitive (string.Equals), so "purple" or a padded string
        // falls through to NONE, and a null name throws NullReferenceException.
        if (name.Equals(PURPLE_TEXT)) {
            return BLOCK_COLOR.PURPLE;
        }
        if (name.Equals(GREEN_TEXT)) {
            return BLOCK_COLOR.GREEN;
        }
        if (name.Equals(RED_TEXT)) {
            return BLOCK_COLOR.RED;
        }
        if (name.Equals(BLUE_TEXT)) {
            return BLOCK_COLOR.BLUE;
        }
        if (name.Equals(YELLOW_TEXT)) {
            return BLOCK_COLOR.YELLOW;
        }
        // The literal "NONE" and any unknown text both land here.
        return BLOCK_COLOR.NONE;
        
    }
    /// <summary>
    /// Inverse of blockCategoryToBlockColorType for the five colours; NONE maps to BlockNone
    /// instead of null.
    /// </summary>
    public BlockData.BlockCategory toBlockCategory()
    {
        switch (color)
        {
            case BLOCK_COLOR.PURPLE:
                return BlockData.BlockCategory.BlockPurple;
            case BLOCK_COLOR.RED:
                return BlockData.BlockCategory.BlockRed;
            case BLOCK_COLOR.GREEN:
                return BlockData.BlockCategory.BlockGreen;
            case BLOCK_COLOR.BLUE:
                return BlockData.BlockCategory.BlockBlue;
            case BLOCK_COLOR.YELLOW:
                return BlockData.BlockCategory.BlockYellow;
            default:
                return BlockData.BlockCategory.BlockNone;
        }
    }
}
