/*
 * Stores a Unity object and a method name as serializable data and turns them into a typed
 * delegate on demand. It also keeps a list of parameter types that describes the expected
 * signature. Subclasses fill that list by overriding the parameterless addMethodParamType hook,
 * which createMethodParamType runs after clearing the list. updateDelegateParameter fills the list
 * instead from a delegate type's Invoke signature.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace dorneRen
{
    [Serializable]
    public class esDelegate
    {
        [SerializeField]
        protected UnityEngine.Object _target = null;
        public UnityEngine.Object target
        {
            set { _target = value; }
            get { return _target; }
        }
        [SerializeField]
        protected string _method = null;
        public string method
        {
            set { _method = value; }
            get { return _method; }
        }

        [SerializeField]
        private List<Type> _parameters = null;
        public List<Type> parameters
        {
            get { return _parameters; }
        }

        public T createDelegate<T>()
        {
            // An unset target or method name yields default(T), which is null for delegate types.
            if (_target == null || string.IsNullOrEmpty(_method)){
                return default(T);
            }
            
            // Binds an instance method of _target by name on every call. The method must match T's
            // signature, or CreateDelegate throws.
            return (T)(object)Delegate.CreateDelegate(typeof(T), _target, _method);
        }

        public void setDelegate(UnityEngine.Object targetObject, string methodName)
        {
            _target = targetObject;
            _method = methodName;
        }

        public void createMethodParamType()
        {
            clearMethodParamType();
            addMethodParamType();
        }

        protected virtual void addMethodParamType()
        {
            
        }

        public void clearMethodParamType()
        {
            // There is nothing to clear until the first addMethodParamType(Type) call creates the
            // list.
            if (_parameters == null){
                return;
            }
            _parameters.Clear();
        }

        public void addMethodParamType(Type type)
        {
            if (_parameters == null){
                _parameters = new List<Type>();
            }
            _parameters.Add(type);
        }

        public void updateDelegateParameter<T>()
        {
            clearMethodParamType();

            // Every delegate type has an Invoke method that carries its signature. For
            // esTimer.onTimer this yields a single entry, esTimer.
            System.Reflection.MethodInfo methodInfo = typeof(T).GetMethod("Invoke");
            System.Reflection.ParameterInfo[] parameters = methodInfo.GetParameters();

            foreach (System.Reflection.ParameterInfo parameter in parameters){
                addMethodParamType(parameter.ParameterType);
            }
        }
    }
}
