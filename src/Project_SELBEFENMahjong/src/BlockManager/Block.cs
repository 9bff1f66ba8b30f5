/*
 * Holds the extra data of a special block: its category, grid dimensions and sizes, bomb flags and
 * a list of bomb positions. Copy clones it, while IsGirdBomb, GridBombDirection and
 * GetGridBombType read the category and grid sizes to classify the bomb. ChangeGirdBombSide swaps
 * rows and columns, which flips that classification between its row and column cases.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockSpecial
{
    public BlockSpecialCategory category;

    public int color_size;

    public int Grid_rows;

    public int Grid_columns;

    public int converter_size;

    public bool hasVertex = true;

    public bool isXBomb;

    public bool isPlusBomb;

    public bool _isColorBomb;

    public IList<Vector3> bombPosList;

    public bool isColorBomb
    {
        get
        {
            return _isColorBomb;
        }
        set
        {
            _isColorBomb = value;
        }
    }

    /// <summary>
    /// Copies every value field, but the clone gets the fresh empty bombPosList made by the
    /// constructor, not the source's positions; a null source yields null.
    /// </summary>
    public static BlockSpecial Copy(BlockSpecial special)
    {
        if (special == null)
        {
            return null;
        }
        BlockSpecial result = new BlockSpecial(special.category);
        result.color_size = special.color_size;
        result.Grid_rows = special.Grid_rows;
        result.Grid_columns = special.Grid_columns;
        result.converter_size = special.converter_size;
        result.hasVertex = special.hasVertex;
        result.isColorBomb = special.isColorBomb;
        result.isXBomb = special.isXBomb;
        result.isPlusBomb = special.isPlusBomb;
        return result;
    }

    public BlockSpecial(BlockSpecialCategory category_)
    {
        category = category_;
        bombPosList = new List<Vector3>();
    }

    /// <summary>
    /// True only for the grid category with both dimensions positive; a grid block with a zero
    /// dimension is not a grid bomb.
    /// </summary>
    public bool IsGirdBomb()
    {
        if (category == BlockSpecialCategory.BlockSpecialBombGrid && Grid_rows > 0 && Grid_columns > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 返回炸弹类型
    /// 0、未知错误
    /// 1、行爆炸
    /// 2、列爆炸
    /// </summary>
    public int GridBombDirection()
    {
        // A 1×1 grid, or one with both dimensions above 1, matches neither branch and yields 0.
        if (category == BlockSpecialCategory.BlockSpecialBombGrid && Grid_rows > 0 && Grid_columns > 0)
        {
            if (Grid_rows == 1 && Grid_columns > 1)
            {
                return 1;
            }
            else if (Grid_rows > 1 && Grid_columns == 1)
            {
                return 2;
            }
        }
        return 0;
    }

    public BlockSpecialGridBombType GetGridBombType()
    {
        if (category != BlockSpecialCategory.BlockSpecialBombGrid)
        {
            return BlockSpecialGridBombType.BlockSpecialGridBombTypeNone;
        }

        // Flags are checked in the order color, X, plus, so a block with several set reports the
        // first one; only when none is set does the shape decide.
        if (isColorBomb)
        {
            return BlockSpecialGridBombType.BlockSpecialGridBombTypeColor;
        }
        else if (isXBomb)
        {
            return BlockSpecialGridBombType.BlockSpecialGridBombTypeX;
        }
        else if (isPlusBomb)
        {
            return BlockSpecialGridBombType.BlockSpecialGridBombTypePlus;
        }
        else if (Grid_rows > 0 && Grid_columns > 0)
        {
            // For example rows 1, columns 4 gives Column; rows 4, columns 1 gives Row; and rows 3,
            // columns 3 or rows 1, columns 1 gives Rhombus.
            if (Grid_rows == 1 && Grid_columns > 1)
            {
                return BlockSpecialGridBombType.BlockSpecialGridBombTypeColumn;
            }
            else if (Grid_rows > 1 && Grid_columns == 1)
            {
                return BlockSpecialGridBombType.BlockSpecialGridBombTypeRow;
            }
            else
            {
                return BlockSpecialGridBombType.BlockSpecialGridBombTypeRhombus;
            }
        }
        else
        {
            return BlockSpecialGridBombType.BlockSpecialGridBombTypeNone;
        }
    }

    public void ChangeGirdBombSide()
    {
        // Swapping turns, for example, rows 1, columns 4 into rows 4, columns 1, so
        // GetGridBombType changes from Column to Row and GridBombDirection from 1 to 2.
        int tmp = Grid_rows;
        Grid_rows = Grid_columns;
        Grid_columns = tmp;
    }

    /// <summary>
    /// 特殊方块类型
    /// </summary>
    public enum BlockSpecialCategory
    {
        BlockSpecialBombColor = 0,              //颜色炸弹
        BlockSpecialBombGrid,                   //九宫格炸弹
        BlockSpecialBombConverter,              //转换器炸弹
    };

    public enum BlockSpecialGridBombType
    {
        BlockSpecialGridBombTypeNone = 0,       //无特殊性质的格子炸弹
        BlockSpecialGridBombTypeColor,          //颜色炸弹
        BlockSpecialGridBombTypeX,              //X炸弹
        BlockSpecialGridBombTypePlus,           //x行x列炸弹
        BlockSpecialGridBombTypeRow,            //行炸弹
        BlockSpecialGridBombTypeColumn,         //列炸弹
        BlockSpecialGridBombTypeRhombus,        //菱形炸弹
        BlockSpecialGridBombTypeMAX,            //最大值
    }
}
