/*
 * Declares two calls with one shared signature, each taking a list of T, an Action<T>, an end
 * Action and a waitUntilFinished flag.
 */
using System;
using System.Collections.Generic;

public interface IThreadProcessor<T>
{
    void Process(List<T> items, Action<T> action, Action endAction, bool waitUntilFinished);
    void MultiProcess(List<T> items, Action<T> action, Action endAction, bool waitUntilFinished);
}
