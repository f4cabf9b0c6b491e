/*
 * Attachment record with an id, file name and path, transmission state fields, photo quality and
 * size, optional GPS readings, and a username.
 */
using System;

namespace MobileFramework.Database.Entity;

public interface IAttachEntity
{
    long Id { get; set; }
    string FileName { get; set; }
    string Path { get; set; }
    bool TrasmissionReady { get; set; }
    /// <summary>
    /// TrasmissionOk is a nullable DateTime, kept apart from the TrasmissionReady flag and the
    /// TrasmissionError text.
    /// </summary>
    DateTime? TrasmissionOk { get; set; }
    string TrasmissionError { get; set; }
    int Quality { get; set; }
    int PhotoSize { get; set; }
    double? Latitude { get; set; }
    double? Longitude { get; set; }
    double? Accuracy { get; set; }
    double? Altitude { get; set; }
    double? AltitudeAccuracy { get; set; }
    DateTime? GpsTimestamp { get; set; }
    string Username { get; set; }
}
