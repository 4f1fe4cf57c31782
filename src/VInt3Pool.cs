/*
 * Supplies VInt3 values through one shared static Instance, and each Pop overload builds a new
 * value from its arguments or the parameterless constructor.
 */
using System.Collections.Generic;

public class VInt3Pool {
  private Queue<VInt3> pool = new Queue<VInt3>();
  public static VInt3Pool Instance = new VInt3Pool();

  private VInt3Pool() {
  }

  public VInt3 Pop() {
    return new VInt3();
  }

  public VInt3 Pop(int x, int y, int z) {
    return new VInt3(x, y, z);
  }

  public void Push(VInt3 v) {
  }

  public void Clear() {
    pool.Clear();
  }

  /// <summary>
  /// Reports how many entries the internal queue holds.
  /// </summary>
  public int Count {
    get { return pool.Count; }
  }
}
