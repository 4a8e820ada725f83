/*
 * Declares the language choices and the generic callback delegate shapes, including ones returning
 * their first parameter's type.
 */
using UnityEngine;

//語言
public enum Language
{
    Chinese,    //繁體中文
    English,    //英文
}
public delegate void K_ActionDelegate();
public delegate void K_ActionDelegate<T1>(T1 obj1);
public delegate void K_ActionDelegate<T1, T2>(T1 obj1, T2 obj2);
public delegate void K_ActionDelegate<T1, T2, T3>(T1 obj1, T2 obj2, T3 obj3);
public delegate void K_ActionDataDelegate<T1>(T1 data);
public delegate T1 K_ActionReDelegate<T1>(T1 obj1);
public delegate T1 K_ActionReDelegate<T1, T2, T3>(T1 obj1, T2 obj2, T3 obj3);
