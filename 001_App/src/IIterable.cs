internal interface IContainer2 {
    IValueSource GetSource();
}
internal interface IValueSource {
    bool HasValue();
    object GetCurrent();
    void Reset();
}
internal interface IIterable<T0> : IContainer2 {
    IIterator<T0> GetEnumerator();
}
internal interface INotifiable {
    void Notify();
}
internal interface IIterator<T0> : IValueSource, INotifiable {
    [System.Runtime.CompilerServices.SpecialName]
    new T0 GetCurrent();
}
