using Fenreria.Shared;

// TableControl and TableEnumerator create the trunk that this names.
[assembly: NamedObject("M2.Table.Manual.ManualCoreLogicTrunk")]
