/*
 * Supplies VInt2 values through one shared static instance, with each Pop overload constructing a
 * new value.
 */
using System.Collections.Generic;

public class VInt2Pool {
  private Queue<VInt2> pool = new Queue<VInt2>();
  public static VInt2Pool Instance = new VInt2Pool();

  /// <summary>
  /// Private, so Instance is the only pool.
  /// </summary>
  private VInt2Pool() {
  }

  public VInt2 Pop() {
    return new VInt2();
  }

  public VInt2 Pop(int x, int y) {
    return new VInt2(x, y);
  }

  public void Push(VInt2 v) {
  }

  public void Clear() {
    pool.Clear();
  }

  public int Count {
    get { return pool.Count; }
  }
}
