// Shared script of the TX device files: init runs on load, the onchange code of the nodes calls
// the other functions.
function init() {
    updateAlarmLimit();
}

// The alarm limit (°C) may not exceed the upper end of the measuring range, which is held in
// tenths of °C (factor 10): both are compared in °C.
function updateAlarmLimit() {
    var range = ScalarRange("p_range");
    var limit = Scalar("p_alarm_limit");
    if (range != null && limit != null && limit.Value > range.Value1 / 10) {
        limit.Value = range.Value1 / 10;
    }
}
