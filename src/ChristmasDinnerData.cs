/*
 * The choices a Christmas dinner game starts with.
 */
using System;

[Serializable]
public class ChristmasDinnerData
{
}
