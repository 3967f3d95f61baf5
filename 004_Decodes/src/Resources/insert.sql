INSERT OR IGNORE INTO instance (id, name) VALUES (@instance_id, @instanceName);
INSERT OR IGNORE INTO cq (id, name) VALUES (@cq_id, @cqName);
INSERT OR REPLACE INTO call (id, callsign, dxcc_id, cont, state_id, cnty_id, grid, cqz, ituz, prefix) VALUES (@call_id, @callsign, @dxcc_id, @cont, @state_id, @cnty_id, @grid, @cqz, @ituz, @prefix);
INSERT INTO data (id, status, triggered, cq_id, call_id, tstamp, mode_id, band_id, db, dt, df, qrg, exchange, distance, bearing, instance_id, b4date, b4mode_id, b4band_id) VALUES (@id, @status, @triggered, @cq_id, @call_id, @tstamp, @mode_id, @band_id, @db, @dt, @df, @qrg, @exchange, @distance, @bearing, @instance_id, @b4date, @b4mode_id, @b4band_id);
INSERT INTO udp (id, data, ip, port) VALUES (@id, @udpdata, @udpip, @udpport);
DELETE FROM udp WHERE id <= @id - @udpreclimit;
