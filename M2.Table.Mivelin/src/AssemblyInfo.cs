using Fenreria.Shared;

// TableEnumerator and TableControl create the trunk this names.
[assembly: NamedObject("M2.Table.Mivelin.MivelinCoreLogicTrunk")]
