/*
 * Declares three post-processing quality levels, from none through low to high.
 */
using UnityEngine;
using UnityEngine.Rendering;

public enum PostProcessingLevel
{
    None,
    Low,
    High
}
