/// <summary>
/// ATENCIÓN!!! 
/// Este enum debe ser identico a la enumeración de los tipos de Accion del editor!!!

/// </summary>
public enum Accion
{
    /// <summary>
    /// Values are positions from 0, so Conversacion is 0 and ActivarAnimaciones is 24.
    /// </summary>
    Conversacion,
    Video,
    IrA,
    Cuestionario,
    AnimacionSprite,
    CambiaVariable,
    Logica,
    CargadorDeNivel,
    CambiaRopa,
    MirarHacia,
    CutScene,
    ApagaEnciende,
    CambiaValorBolso,
    PonerEn,
    Destruye,
    Delay,
    CierraBolso,
    WaitUntilEndAnimation,
    KeepMenu,
    SoundByDemand,
    PedirLogroAGestion,
    PedirComprobacionFinJuego,
    PedirIncrementarContador,
    MasError,
    /// <summary>
    /// Add new kinds after this one; inserting earlier renumbers every later kind.
    /// </summary>
    ActivarAnimaciones,
}
