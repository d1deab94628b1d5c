/*
 * Declares NA as 0, then c, i, n, o as 1 through 4.
 */
using UnityEngine;

public enum letras
{
	NA,
	c,i,n,o
}
