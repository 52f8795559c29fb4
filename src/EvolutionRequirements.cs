/*
 * Carries a single read-only level, passed to evolution checks.
 */
using UnityEngine;

public class EvolutionRequirements
{
  int _level;

  public EvolutionRequirements(int level)
  {
    _level = level;
  }

  public int level
  {
    get { return _level; }
  }
}
