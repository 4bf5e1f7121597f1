/*
 * SystemException that keeps a line and column and appends them to its message, so ("Bad", 3, 7)
 * gives "Bad. At (3,7)".
 */
using System;
using UnityEngine;

internal class PositionException : SystemException
{
	public PositionException(string message, int line, int col) : base(string.Format("{0}. At ({1},{2})", message, line, col))
	{
		this.line = line;
		this.column = col;
	}

	public int Line
	{
		get
		{
			return this.line;
		}
	}

	public int ColumnAt
	{
		get
		{
			return this.column;
		}
	}

	int line;

	int column;
}
