/*
 * Keeps rail homing statistics in five integer variables that are reached only through the get and
 * set delegates given at construction, so the values live wherever those delegates store them.
 * Update counts every homing and adds each nonzero offset to either the positive or the negative
 * error count and distance total. ResetHomingStatistics sets all five variables to zero.
 */
using M2.Interfaces.TableControl;
using System;

namespace M2.Table.Syvenex
{
  internal class RailHomingStatistics : IHomingStatistics
  {
    private const int NumberOfHomingOperations = 42;
    private const int TotalNumberOfPositiveHomingErrors = 36;
    private const int TotalPositiveHomingDistance = 37;
    private const int TotalNumberOfNegativeHomingErrors = 38;
    private const int TotalNegativeHomingDistance = 39;

    /// <summary>
    /// These read and write a variable by index, and the constants above are the indices used.
    /// </summary>
    private readonly Func<int, int> _getVariable;
    private readonly Action<int, int> _setVariable;

    public RailHomingStatistics(Func<int, int> getVariable, Action<int, int> setVariable)
    {
      _getVariable = getVariable;
      _setVariable = setVariable;
    }

    public int HomingCount
    {
      get
      {
        return _getVariable(NumberOfHomingOperations);
      }
    }

    public int HomingPositiveErrorCount
    {
      get
      {
        return _getVariable(TotalNumberOfPositiveHomingErrors);
      }
    }

    public int HomingPositiveErrorTotal
    {
      get
      {
        return _getVariable(TotalPositiveHomingDistance);
      }
    }

    public int HomingNegativeErrorCount
    {
      get
      {
        return _getVariable(TotalNumberOfNegativeHomingErrors);
      }
    }

    public int HomingNegativeErrorTotal
    {
      get
      {
        return _getVariable(TotalNegativeHomingDistance);
      }
    }

    public void ResetHomingStatistics()
    {
      _setVariable(NumberOfHomingOperations, 0);
      _setVariable(TotalNumberOfPositiveHomingErrors, 0);
      _setVariable(TotalPositiveHomingDistance, 0);
      _setVariable(TotalNumberOfNegativeHomingErrors, 0);
      _setVariable(TotalNegativeHomingDistance, 0);
    }

    /// <summary>
    /// The sign of px picks which pair of variables changes, and its magnitude is added to the
    /// distance total. For example, px = -3 raises the negative error count by 1 and the negative
    /// distance total by 3, while px = 0 only raises the homing count.
    /// </summary>
    public void Update(int px)
    {
      int numberOfHomingOperations = _getVariable(NumberOfHomingOperations) + 1;
      _setVariable(NumberOfHomingOperations, numberOfHomingOperations);

      // Because px is an int, this test is true for any nonzero value.
      if (System.Math.Abs(px) > double.Epsilon)
      {
        int errorCountIndex = px < 0 ? TotalNumberOfNegativeHomingErrors : TotalNumberOfPositiveHomingErrors;
        int errorTotalIndex = px < 0 ? TotalNegativeHomingDistance : TotalPositiveHomingDistance;

        int errorCount = _getVariable(errorCountIndex) + 1;
        int errorTotal = _getVariable(errorTotalIndex) + System.Math.Abs(px);

        _setVariable(errorCountIndex, errorCount);
        _setVariable(errorTotalIndex, errorTotal);
      }
    }
  }
}
