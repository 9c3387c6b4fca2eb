/*
 * Contract for an object pool: a growth callback, plus push, get and lookup.
 */
using UnityEngine;

public interface IPool 
{
    System.Action GrowPool { get; set; }
    void Push<T>(ref T obj);
    void Get<T>(out T obj);
    bool Find<T>(T obj);
}
