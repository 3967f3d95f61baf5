INSERT INTO data (call, dxcc, cont, iota, state, cnty, cqz, ituz, pfx, grid, band, freq, mode, submode, date, time, lotw, eqsl, qsl, name, qth, address, station)
VALUES (@call, @dxcc, @cont, @iota, @state, @cnty, @cqz, @ituz, @pfx, @grid, @band, @freq, @mode, @submode, @date, @time, @lotw, @eqsl, @qsl, @name, @qth, @address, @station);
