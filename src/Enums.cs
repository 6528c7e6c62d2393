/*
 * Item and equipment categories; Container compares ItemType names as strings, so renaming a value
 * changes where items go.
 */
using UnityEngine;

public enum ItemType {Consumeable, Equipment}
public enum EquipmentType { MainHandOne, MainHandTwo, OffHand, Head, Body, Boot}
public enum ConsumableType {Potion}
public enum PotionType {HealthPotion, ManaPotion, HybridPotion}
public enum Scenes {Menu, World, Battle, Status}
