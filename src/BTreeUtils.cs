/*
 * Declares two empty classes, BTreeUtils and BNodeIterator, with no members.
 */
using UnityEngine;

public class BTreeUtils
{}

public class BNodeIterator
{}
