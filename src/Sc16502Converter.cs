/*
 * Declares Sc16502Converter as an empty class with no fields or methods.
 */
using LuaInterface;
using UnityEngine;

public class Sc16502Converter
{}
