CREATE INDEX IF NOT EXISTS idx_data_call ON data (call);
CREATE INDEX IF NOT EXISTS idx_data_dxcc ON data (dxcc);
CREATE INDEX IF NOT EXISTS idx_data_grid ON data (grid);
